create table blog_entries (
    pk integer primary key,
    title varchar(255),
    body text,
    entrytype integer,
    entered datetime
);
